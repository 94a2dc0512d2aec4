CREATE TABLE "Universities" ("Id" serial PRIMARY KEY, "Name" text, "Province" text, "Degree" text, "Merit1" integer NOT NULL, "Merit2" integer NOT NULL);
CREATE TABLE "Students" ("Id" serial PRIMARY KEY, "FullName" text, "Username" text, "Password" text, "SignUpDate" text);
CREATE TABLE "Applies" ("Id" serial PRIMARY KEY, "UniversityName" text, "Username" text);
CREATE TABLE "Inboxes" ("Id" serial PRIMARY KEY, "Sender" text, "Receiver" text, "Message" text, "Reply" text);
INSERT INTO "Universities" ("Name", "Province", "Degree", "Merit1", "Merit2") VALUES
('Punjab University', 'Punjab', 'Computer Science', 70, 74),
('Lahore Institute of Technology', 'Punjab', 'Computer Science', 85, 89),
('King Edward Medical College', 'Punjab', 'Medicine', 90, 92),
('Karachi University', 'Sindh', 'Computer Science', 75, 79),
('Mehran Engineering University', 'Sindh', 'Engineering', 65, 69),
('Peshawar University', 'Khyber Pakhtunkhwa', 'Engineering', 72, 76);
